<?xml version="1.0" encoding="utf-8"?>
<template>
  <maintemplate>&lt;div class="CBLVItem__MODULE_ID"&gt;[DATA]&lt;/div&gt;</maintemplate>
  <articleTemplate>[Image] [Title] [CreatedDate]&lt;br/&gt;[Description] [ReadMore]</articleTemplate>
</template>
