<template>
  <maintemplate>&lt;ul class="Normal"&gt;[DATA]&lt;/ul&gt;</maintemplate>
  <commentTemplate>&lt;li&gt;[RelatedTitle] [ReadMore]&lt;/li&gt;</commentTemplate>
</template>
